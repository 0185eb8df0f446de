-- A few rows in each table, shared by the example and the tests.

INSERT INTO T_Province (ProvinceID, ProvinceName, DistrictName) VALUES
(1, 'Zhejiang', 'East'),
(2, 'Jiangsu', 'East'),
(3, 'Guangdong', 'South');

INSERT INTO T_City (CityID, ProvinceID, CityName) VALUES
(101, 1, 'Hangzhou'),
(102, 1, 'Ningbo'),
(201, 2, 'Suzhou'),
(301, 3, 'Guangzhou');

INSERT INTO T_SsStep (StepID, StepName) VALUES
(0, 'World heritage'),
(1, 'National'),
(2, 'Provincial'),
(3, 'City'),
(4, 'Local');

-- Spot 6 is inactive; spot 3 lies in two cities.
INSERT INTO T_ScenicSpots (SmID, SmX, SmY, SsName, SsState, SsStep, AddPersonID, VerifyID, AddTime, VerifyTime) VALUES
(1, 120.15, 30.25, 'West Lake 西湖', 1, 0, 11, 21, '2026-03-01T09:30:00', '2026-03-02T10:00:00'),
(2, 120.10, 30.24, 'Lingyin Temple', 1, 2, 11, 21, '2026-03-01T09:40:00', '2026-03-02T10:05:00'),
(3, 120.50, 30.10, 'Qiantang River', 1, 1, 12, 21, '2026-03-03T14:00:00', '2026-03-04T08:15:00'),
(4, 120.59, 31.32, 'Lingering Garden', 1, 1, 12, 22, '2026-03-05T11:00:00', '2026-03-06T16:45:00'),
(5, 113.30, 23.18, 'Baiyun Mountain', 1, 3, 13, 22, '2026-03-07T08:00:00', '2026-03-08T09:00:00'),
(6, 113.25, 23.10, 'Old Fort', 0, 4, 13, 22, '2026-03-07T08:30:00', '2026-03-08T09:30:00'),
(7, 121.55, 29.87, 'Tianyi Pavilion', 1, 4, 12, 21, '2026-03-09T13:20:00', '2026-03-10T17:00:00');

INSERT INTO T_SsToCity (SsID, SmID, CityID) VALUES
(1, 1, 101),
(2, 2, 101),
(3, 3, 101),
(3, 3, 102),
(4, 4, 201),
(5, 5, 301),
(6, 6, 301),
(7, 7, 102);

INSERT INTO T_Hotel (HtID, HtName, HtContactor, HtPhone, HtFax, HtDescribe, HtStarLevel, HtLevel, HtState, HtCapatity, HtUrl, HtCityID, HtPrice, AddPersonID, VerifyID, AddTime, VerifyTime) VALUES
(1, 'Lakeside Hotel', 'Wang Li', '0571-87001001', '0571-87001002', 'Rooms facing the lake', 4, 1, 1, 220, 'http://lakeside.example', 101, '680-1200', 11, 21, '2026-04-01T09:00:00', '2026-04-02T09:00:00'),
(2, 'Garden Inn', 'Zhao Min', '0571-87002001', '0571-87002002', 'A quiet inn near the temple', 3, 2, 1, 90, 'http://gardeninn.example', 101, '380-560', 11, 21, '2026-04-01T10:00:00', '2026-04-02T10:00:00'),
(3, 'Harbour Hotel', 'Chen Gang', '0574-87003001', '0574-87003002', 'By the river mouth', 4, 1, 1, 300, 'http://harbour.example', 102, '520-900', 12, 21, '2026-04-03T09:00:00', '2026-04-04T09:00:00'),
(4, 'Canal Hotel', 'Liu Yan', '0512-87004001', '0512-87004002', 'On the old canal', 5, 1, 1, 410, 'http://canal.example', 201, '900-1800', 12, 22, '2026-04-05T09:00:00', '2026-04-06T09:00:00'),
(5, 'Pearl River Hotel', 'Huang Bo', '020-87005001', '020-87005002', 'Near the mountain gate', 3, 2, 1, 150, 'http://pearlriver.example', 301, '300-500', 13, 22, '2026-04-07T09:00:00', '2026-04-08T09:00:00');

INSERT INTO T_Restaurant (RtID, RtName, RtContactor, RtPhone, RtFax, RtDescribe, RtStarLevel, RtLevel, RtState, RtCityID, RtFeature, RtCapatity, RtUrl, RtPrice, AddPersonID, VerifyID, AddTime, VerifyTime) VALUES
(1, 'Lake Pavilion Restaurant', 'Sun Hua', '0571-87101001', '0571-87101002', 'Old restaurant on the lake shore', 4, 1, 1, 101, 'Vinegar fish', 260, 'http://lakepavilion.example', '80-200', 11, 21, '2026-05-01T09:00:00', '2026-05-02T09:00:00'),
(2, 'Seafood House', 'Xu Jing', '0574-87102001', '0574-87102002', 'Fish from the harbour', 3, 2, 1, 102, 'Yellow croaker', 120, 'http://seafood.example', '60-150', 12, 21, '2026-05-03T09:00:00', '2026-05-04T09:00:00'),
(3, 'Noodle Hall', 'Zhou Lin', '0512-87103001', '0512-87103002', 'Noodles by the canal', 2, 3, 1, 201, 'Noodles in clear soup', 60, 'http://noodles.example', '20-40', 12, 22, '2026-05-05T09:00:00', '2026-05-06T09:00:00'),
(4, 'Dim Sum Palace', 'Lin Feng', '020-87104001', '020-87104002', 'Morning tea', 3, 2, 1, 301, 'Shrimp dumplings', 180, 'http://dimsum.example', '50-120', 13, 22, '2026-05-07T09:00:00', '2026-05-08T09:00:00');

INSERT INTO T_OtherLocation (OlID, OlName, OlContactor, OlPhone, OlFax, OlDescribe, OlSort, OlLevel, OlState, OlCapatity, OlFeature, OlUrl, OlCityID, OlPrice, AddPersonID, VerifyID, AddTime, VerifyTime) VALUES
(1, 'Tourist Centre', 'He Ping', '0571-87201001', '0571-87201002', 'Maps and guides', 1, 1, 1, 40, 'Free maps', 'http://centre.example', 101, 'free', 11, 21, '2026-06-01T09:00:00', '2026-06-02T09:00:00'),
(2, 'Bike Hire', 'Ma Rui', '0574-87202001', '0574-87202002', 'Bicycles by the day', 2, 2, 1, 80, 'Tandem bicycles', 'http://bikes.example', 102, '30 a day', 12, 21, '2026-06-03T09:00:00', '2026-06-04T09:00:00'),
(3, 'Taxi Stand', 'Guo Qiang', '020-87203001', '020-87203002', 'Taxis at the mountain gate', 3, 3, 1, 20, 'Open all night', 'http://taxi.example', 301, 'by meter', 13, 22, '2026-06-05T09:00:00', '2026-06-06T09:00:00');

-- Spot 2 has only a withdrawn description (SdState 0).
INSERT INTO T_SsDescribe (SdID, SsID, SdState, SdDescribe) VALUES
(1, 1, 1, 'A freshwater lake with causeways, temples and gardens on its shores.'),
(2, 3, 1, 'A river known for its tidal bore in autumn.'),
(3, 4, 1, 'A classical garden of halls, rockeries and covered walks.'),
(4, 2, 0, 'Withdrawn text.');

INSERT INTO T_SsType (SsTypeID, SsTypeName, SsBigTypeName) VALUES
(1, 'Lake', 'Nature'),
(2, 'Temple', 'Culture'),
(3, 'River', 'Nature'),
(4, 'Garden', 'Culture'),
(5, 'Mountain', 'Nature');

INSERT INTO T_SsToType (SsID, SsTypeID) VALUES
(1, 1), (2, 2), (3, 3), (4, 4), (5, 5), (7, 2);

INSERT INTO T_Behavior (BeID, BeName) VALUES
(1, 'Boating'),
(2, 'Sightseeing'),
(3, 'Hiking');

INSERT INTO T_SsToBe (SsID, BeID) VALUES
(1, 1), (2, 2), (3, 2), (4, 2), (5, 3), (7, 2);

-- Image 3 is hidden (SiState 0).
INSERT INTO T_SsImages (SiID, SiState, SiUrl) VALUES
(1, 1, 'images/westlake-1.jpg'),
(2, 1, 'images/westlake-2.jpg'),
(3, 0, 'images/westlake-old.jpg'),
(4, 1, 'images/lingyin.jpg');

INSERT INTO T_SsToSi (SsID, SiID) VALUES
(1, 1), (1, 2), (1, 3), (2, 4);
